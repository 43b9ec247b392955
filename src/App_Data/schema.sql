-- Banco do back office (PostgreSQL): tabelas e carga inicial. Colunas = propriedades das entidades em minúsculas.
CREATE TABLE configurationsystem (idconfigurationsystem serial PRIMARY KEY, name varchar(100) NOT NULL, colorsystem varchar(20) NOT NULL);
CREATE TABLE form (idform serial PRIMARY KEY, name varchar(50) NOT NULL UNIQUE, descricao varchar(100), create_user int, user_modified int);
CREATE TABLE profile (idprofile serial PRIMARY KEY, name varchar(100) NOT NULL, createuser int, usermodified int);
CREATE TABLE profilexform (id_profile_form serial PRIMARY KEY, id_profile int NOT NULL REFERENCES profile, id_form int NOT NULL REFERENCES form,
  flsearch boolean NOT NULL DEFAULT false, flcreate boolean NOT NULL DEFAULT false, flupdate boolean NOT NULL DEFAULT false, fldelete boolean NOT NULL DEFAULT false,
  create_user int, user_modified int);
CREATE TABLE users (iduser serial PRIMARY KEY, login varchar(50) NOT NULL UNIQUE, password varchar(100) NOT NULL, name varchar(100) NOT NULL,
  email varchar(100) UNIQUE, idcompany int NOT NULL, idprofile int NOT NULL REFERENCES profile);
CREATE TABLE funcionario (idfuncionario serial PRIMARY KEY, nome varchar(100) NOT NULL, idcompany int NOT NULL, dataadmissao date NOT NULL);
CREATE TABLE map (id_map serial PRIMARY KEY, description varchar(100) NOT NULL, id_parent int REFERENCES map, fl_active boolean NOT NULL DEFAULT false);
CREATE TABLE page (id_page serial PRIMARY KEY, name_menu varchar(100) NOT NULL, url varchar(200) NOT NULL UNIQUE, content text, id_map int REFERENCES map,
  create_user int, user_modified int);
CREATE TABLE producttype (idproducttype serial PRIMARY KEY, name varchar(100) NOT NULL, create_user int, user_modified int);
CREATE TABLE product (idproduct serial PRIMARY KEY, descricao varchar(100) NOT NULL, idproducttype int NOT NULL REFERENCES producttype,
  idcustomer int NOT NULL REFERENCES funcionario, create_user int, user_modified int);
CREATE TABLE computer (idcomputer serial PRIMARY KEY, description varchar(100) NOT NULL, create_user int, user_modified int);
CREATE TABLE computerxproduct (idcomputerxproduct serial PRIMARY KEY, idcomputer int NOT NULL REFERENCES computer, idproduct int NOT NULL REFERENCES product,
  create_user int, user_modified int);
CREATE TABLE customerxproduct (idcustomerxproduct serial PRIMARY KEY, idcustomer int NOT NULL REFERENCES funcionario, idproduct int NOT NULL REFERENCES product,
  create_user int, user_modified int);
CREATE TABLE cargo (idcargo serial PRIMARY KEY, nome varchar(100) NOT NULL, createuser int, usermodified int);
CREATE TABLE loja (idloja serial PRIMARY KEY, nome varchar(100) NOT NULL, createuser int, usermodified int);

INSERT INTO configurationsystem (name, colorsystem) VALUES ('CORE Back Office', '#1f6fb2');
-- Uma tela por controller; os ids de 1 a 13 são os de FormEnum.
INSERT INTO form (idform, name, descricao) VALUES (1, 'User', 'Usuários'), (2, 'Profile', 'Perfis'), (3, 'Form', 'Telas'), (4, 'ProfileForm', 'Acessos'),
  (5, 'Funcionario', 'Funcionários'), (6, 'Product', 'Produtos'), (7, 'ProductType', 'Tipos de produto'), (8, 'Configuration', 'Configuração'),
  (9, 'ComputerProduct', 'Produto x CPU'), (10, 'Computer', 'Computadores'), (11, 'CustomerProduct', 'Cliente x Produto'), (12, 'Loja', 'Lojas'),
  (13, 'Cargo', 'Cargos'), (14, 'Page', 'Páginas'), (15, 'Map', 'Mapa do site');
ALTER SEQUENCE form_idform_seq RESTART WITH 16;
INSERT INTO profile (name) VALUES ('Administrador');
INSERT INTO profilexform (id_profile, id_form, flsearch, flcreate, flupdate, fldelete) SELECT 1, idform, true, true, true, true FROM form;
-- Senha "admin", gravada como hash (Core.Security.PasswordHash).
INSERT INTO users (login, password, name, email, idcompany, idprofile) VALUES ('admin', 'krV+tb6eGSYZg0KmXk0F4uywoj/xYSHKke8QCadn7G5D9Ei/dr3L3hf8vNlFYfAB', 'Administrador', 'admin@core.local', 1, 1);
INSERT INTO funcionario (nome, idcompany, dataadmissao) VALUES ('Ana Souza', 1, current_date - 40), ('Bruno Lima', 1, current_date - 400);
INSERT INTO map (description, id_parent, fl_active) VALUES ('Site', NULL, true), ('Institucional', 1, true);
INSERT INTO page (name_menu, url, content, id_map) VALUES ('Sobre', 'sobre', '<h2>Sobre nós</h2><p>Página institucional.</p>', 2);
INSERT INTO cargo (nome) VALUES ('Gerente'), ('Vendedor');
INSERT INTO loja (nome) VALUES ('Matriz');
INSERT INTO producttype (name) VALUES ('Software');
INSERT INTO product (descricao, idproducttype, idcustomer) VALUES ('Sistema de Gestão', 1, 1);
INSERT INTO computer (description) VALUES ('Servidor 01');
INSERT INTO computerxproduct (idcomputer, idproduct) VALUES (1, 1);
INSERT INTO customerxproduct (idcustomer, idproduct) VALUES (1, 1);
